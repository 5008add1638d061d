-- The tables of the SingleTouchPayroll database.
CREATE TABLE messagexchangestatus (
    conversation_id text,
    send_date timestamp,
    status_code text,
    status_desc text,
    last_update timestamp,
    action text,
    int_tran_id text,
    send_flag text,
    filename text,
    business_role text,
    message_id text,
    currentuser text,
    declarationname text
);

-- The company's details: one row.
CREATE TABLE cinfo (
    abn text
);

CREATE TABLE employee (
    payroll_number_id text PRIMARY KEY,
    firstname text
);

-- One row a pay of an employee.
CREATE TABLE pay (
    payroll_number_id text REFERENCES employee,
    paid_date date,
    gross_pay numeric(12, 2),
    tax_hold numeric(12, 2)
);
